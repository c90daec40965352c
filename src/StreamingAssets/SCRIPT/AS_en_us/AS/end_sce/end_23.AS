Ending 23
end()
