Ending 29
end()
