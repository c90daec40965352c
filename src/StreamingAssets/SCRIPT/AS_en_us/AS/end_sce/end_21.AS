Ending 21
end()
